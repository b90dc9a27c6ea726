/*
 * Defines the syntax-tree node for a REPLACE statement, with seven children: the REPLACE and INTO
 * keywords, an insertion target, an overwrite clause, a values source, a PARTITIONED BY clause and
 * an optional CLUSTERED BY clause. The public-facing constructors check the six required children
 * for null and then hand off to protected constructors that only store fields. Other constructors
 * build error nodes that keep location or raw text and leave the children unset. GetSlot and
 * SlotCount expose the children by index, the nested Serializer writes and reads them in that same
 * order, and Copy, Replace and the nested Builder rebuild the node through DrEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Druid.Sql.Ast
{
    /// <summary>
    /// The statement is filed under the DML category and under the INSERT grammar element, so any
    /// code grouping nodes by these attributes treats REPLACE as a kind of insert.
    /// </summary>
    [Category ("DML", true, false)]
    [GrammarElement ("INSERT", true, false)]
    public class DrReplaceStatement : SqlDataManipulationLanguage
    {
        /// <summary>
        /// All seven children are readonly, so a node never changes after construction; edits go
        /// through Copy, Replace or Builder, each of which creates a new node.
        /// </summary>
        public readonly SqlKeyword REPLACE;
        public readonly SqlKeyword Into;
        public readonly SqlInsertionTarget InsertionTarget;
        public readonly DrOverwriteClause Overwrite;
        public readonly SqlInsertIntoValues Values;
        public readonly DrPartitionedBy PartitionedBy;
        /// <summary>
        /// This is the only child wrapped in Option; MemberValidation does not check it, so a
        /// statement without a CLUSTERED BY clause is valid.
        /// </summary>
        public readonly Option<DrClusteredBy> ClusteredBy;

        public const string NodeName = "ReplaceStatement";
        /// <summary>
        /// Reading this field in each constructor forces the class's static initializers, including
        /// this one, to run before the instance is used. Without a static constructor the runtime
        /// may otherwise put that off.
        /// </summary>
        private static readonly Nil InitToken = DrLanguageServices.InitToken;

        public string CodeUnitCategory
        {
            get { return "DML"; }
        }

        /// <summary>
        /// REPLACE is reported with the same relation kind and element kind as an INSERT.
        /// </summary>
        public RelationKind RelationKind => RelationKind.Insert;

        public ElementKind GetElementKind()
        {
            return ElementKind.Insert;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null child throws before any
        /// field is assigned. Passing 0 picks the overload that takes the unused __filler argument
        /// and skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrReplaceStatement (SqlKeyword rEPLACE, SqlKeyword into, SqlInsertionTarget insertionTarget, 
            DrOverwriteClause overwrite, SqlInsertIntoValues values, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy)
            : this (MemberValidation(rEPLACE, into, insertionTarget, overwrite, values, partitionedBy) ? rEPLACE : null, into, insertionTarget, overwrite, values, partitionedBy, clusteredBy, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rEPLACE, SqlKeyword into, SqlInsertionTarget insertionTarget, 
            DrOverwriteClause overwrite, SqlInsertIntoValues values, DrPartitionedBy partitionedBy)
        {
            // The conditional chain checks the children in declaration order and reports only the
            // first null one. For example, if both into and values are null, the exception names
            // "Into". ClusteredBy is not checked.
            string argument = rEPLACE == null ? "REPLACE" 
                : into == null ? "Into" 
                : insertionTarget == null ? "InsertionTarget" 
                : overwrite == null ? "Overwrite" 
                : values == null ? "Values" 
                : partitionedBy == null ? "PartitionedBy" 
                : null;
            if (argument != null)
            {
                throw new ArgumentNullException (argument, "DrReplaceStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor only stores the children without checking them. Serializer.CreateObject
        /// calls it directly, so a deserialized node is not validated again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrReplaceStatement (SqlKeyword rEPLACE, SqlKeyword into, SqlInsertionTarget insertionTarget, DrOverwriteClause overwrite,
            SqlInsertIntoValues values, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy, int __filler)
            : base (0)
        {
            // The discarded read makes sure static initialization has happened; it has no other
            // effect.
            var _ = InitToken;  
            REPLACE = rEPLACE;
            Into = into;
            InsertionTarget = insertionTarget;
            Overwrite = overwrite;
            Values = values;
            PartitionedBy = partitionedBy;
            ClusteredBy = clusteredBy;
        }

        // Constructor for non error node creation
        [ExcludeFromCodeCoverage]
        internal DrReplaceStatement (SqlKeyword rEPLACE, SqlKeyword into, SqlInsertionTarget insertionTarget, DrOverwriteClause overwrite, 
            SqlInsertIntoValues values, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy, ref LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(rEPLACE, into, insertionTarget, overwrite, values, partitionedBy) ? rEPLACE : null,
                into, insertionTarget, overwrite, values, partitionedBy, clusteredBy)
        {
        }

        // Constructor for building normal children nodes with location info
        [ExcludeFromCodeCoverage]
        protected DrReplaceStatement (ref LocationInfo locationInfo, SqlKeyword rEPLACE, SqlKeyword into, SqlInsertionTarget insertionTarget,
            DrOverwriteClause overwrite, SqlInsertIntoValues values, DrPartitionedBy partitionedBy, Option<DrClusteredBy> clusteredBy)
            : base (ref locationInfo, false)
        {
            var _ = InitToken;  
            REPLACE = rEPLACE;
            Into = into;
            InsertionTarget = insertionTarget;
            Overwrite = overwrite;
            Values = values;
            PartitionedBy = partitionedBy;
            ClusteredBy = clusteredBy;
        }

        /// <summary>
        /// This builds a node with location but no children, and isError chooses whether the base
        /// marks it as an error. All child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrReplaceStatement (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
            var _ = InitToken;  
        }

        /// <summary>
        /// This is an error node built from raw text when parsing fails. NodeFactory uses it, and
        /// its children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrReplaceStatement (Sequence <PlainAtom> text)
            : base (text)
        {
            var _ = InitToken;  
        }

        /// <summary>
        /// This always marks the node as an error through the base constructor, and leaves every
        /// child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrReplaceStatement (ref LocationInfo locationInfo)
            : base (ref locationInfo, isError: true)
        {
            var _ = InitToken;  
        }

        /// <summary>
        /// This wraps a single atom through the base class and leaves every child null, just like
        /// the other non-validating constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrReplaceStatement (PlainAtom node)
            : base (node)
        {
            var _ = InitToken; 
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return DrConstants.ReplaceStatement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            // The slot indexes follow the field order 0 to 6, and must match SlotCount and the
            // order in Serializer.WriteChildren.
            switch (index)
            {
            case 0: return slot.Fill (REPLACE);
            case 1: return slot.Fill (Into);
            case 2: return slot.Fill (InsertionTarget);
            case 3: return slot.Fill (Overwrite);
            case 4: return slot.Fill (Values);
            case 5: return slot.Fill (PartitionedBy);
            // ClusteredBy fills the slot through the Option, so an absent clause is handled by
            // Option.Fill rather than by passing null to slot.Fill.
            case 6: return ClusteredBy.Fill (ref slot);
            // Any index outside 0 to 6 throws. A caller looping over children must stop at
            // SlotCount.
            default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must stay equal to the number of cases in GetSlot.
            get { return 7; }
        }

        /// <summary>
        /// The factory gives the shared node machinery a way to create error nodes of this type,
        /// from a location or from text, and to open a Builder over an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DrReplaceStatement, Builder>
        {
            protected override DrReplaceStatement CreateErrorNode (ref LocationInfo location)
            {
                return new DrReplaceStatement (ref location);
            }

            protected override DrReplaceStatement CreateErrorNode (Sequence <PlainAtom> text)
            {
                return new DrReplaceStatement (text);
            }

            public override Builder CreateBuilder (DrReplaceStatement node)
            {
                return new Builder (node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory <DrReplaceStatement, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return factory ?? (factory = new NodeFactory ());
            }
        }
        private static NodeFactory factory;

        /// <summary>
        /// The class is exported as an ISerializerDelegate through MEF, and its Key returns
        /// uniqueKey to identify this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer <DrReplaceStatement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren (DrReplaceStatement node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly: six children,
                // then the Option written through its own Serialize.
                ctx.Write<SqlKeyword>(node.REPLACE);
                ctx.Write<SqlKeyword>(node.Into);
                ctx.Write<SqlInsertionTarget>(node.InsertionTarget);
                ctx.Write<DrOverwriteClause>(node.Overwrite);
                ctx.Write<SqlInsertIntoValues>(node.Values);
                ctx.Write<DrPartitionedBy>(node.PartitionedBy);
                node.ClusteredBy.Serialize(ctx);
            }

            protected override DrReplaceStatement CreateObject (SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so each ctx.Read() takes the next child in
                // the order WriteChildren used. The final 0 selects the constructor that skips
                // validation.
                return new DrReplaceStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlInsertionTarget)ctx.Read(),
                    (DrOverwriteClause)ctx.Read(), (SqlInsertIntoValues)ctx.Read(), (DrPartitionedBy)ctx.Read(), Option<DrClusteredBy>.Read(ctx), 0);
            }
        }

        // Important this value must be unique across the dialect, for serialization
        private const long uniqueKey = 639276723716810685L;

        [ExcludeFromCodeCoverage]
        public DrReplaceStatement Copy (SqlInsertionTarget insertionTarget = null, DrOverwriteClause overwrite = null, SqlInsertIntoValues values = null, 
            DrPartitionedBy partitionedBy = null, Option<DrClusteredBy>? clusteredBy = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // REPLACE and Into always come from this node; the method has no parameters for them.
            // A null argument keeps the current child. For clusteredBy, null keeps the current
            // Option, while any supplied Option, even an empty one, replaces it.
            var copy = DrEmit.Instance.CreateReplaceStatement (REPLACE, Into, insertionTarget ?? InsertionTarget, overwrite ?? Overwrite, values ?? Values, 
                partitionedBy ?? PartitionedBy, (clusteredBy != null ? (Option<DrClusteredBy>)clusteredBy : ClusteredBy));
            // TrackCopy links the new node to this one through the optional token source, so the
            // copy can be related back to its source.
            TrackCopy (copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the two keywords and the Option, goes through the replacer
            // context, and a new node is built from the results rather than this one being
            // changed.
            return DrEmit.Instance.CreateReplaceStatement(ctx.Apply(REPLACE), ctx.Apply(Into), ctx.Apply(InsertionTarget),
                ctx.Apply(Overwrite), ctx.Apply(Values), ctx.Apply(PartitionedBy), ctx.Apply(ClusteredBy));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return DrLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DrReplaceStatement>
        {
            /// <summary>
            /// The builder holds only the five non-keyword children, so the keywords of a built
            /// node always come from Origin or from DrEmit.
            /// </summary>
            private Member<SqlInsertionTarget> insertionTarget;
            private Member<DrOverwriteClause> overwrite;
            private Member<SqlInsertIntoValues> values;
            private Member<DrPartitionedBy> partitionedBy;
            private Member<DrClusteredBy> clusteredBy;

            /// <summary>
            /// When an origin is given, each member starts from that node's value. ClusteredBy is
            /// set only when the origin has one, so the member otherwise stays unset.
            /// </summary>
            public Builder (DrReplaceStatement origin = null)
                : base (origin)
            {
                if (origin != null)
                {
                    insertionTarget.Value = origin.InsertionTarget;
                    overwrite.Value = origin.Overwrite;
                    values.Value = origin.Values;
                    partitionedBy.Value = origin.PartitionedBy;
                    if (origin.ClusteredBy.HasValue)
                    {
                        clusteredBy.Value = origin.ClusteredBy.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return DrConstants.ReplaceStatement; }
            }

            public SqlInsertionTarget InsertionTarget
            {
                get { return insertionTarget.Value; }

                set
                {
                    // Null is rejected for the required members. ClusteredBy's setter below has no
                    // such check, so assigning null to it is accepted.
                    insertionTarget.SetValue(value ?? throw new ArgumentNullException ("value", 
                            "InsertionTarget value can't be null."), this);
                }
            }

            public TBuilder GetInsertionTargetBuilder<TNode,TBuilder> (IBuilderFactory <TNode,TBuilder> factory)
                where TNode : SqlInsertionTarget
                where TBuilder : BaseBuilder, IAstBuilder <TNode>        
            {
                return ((IBaseBuilder)this).GetBuilder<SqlInsertionTarget, TNode, TBuilder>(factory, ref insertionTarget);
            }
               
            public void SetInsertionTargetBuilder <TNode> (IAstBuilder <TNode> builder)
                where TNode : SqlInsertionTarget
            {   
                insertionTarget.SetBuilder (builder, this);
            }

            public MemberProxy <SqlInsertionTarget> GetInsertionTargetSlot ()
            {
                // The proxy holds a ref-returning lambda to the backing member field, so changes
                // made through it affect this builder's own member rather than a copy.
                return CreateMemberProxy<Builder,SqlInsertionTarget>(this, b => ref b.insertionTarget);
            }

            public DrOverwriteClause Overwrite
            {
                get { return overwrite.Value; }

                set
                {
                    overwrite.SetValue(value ?? throw new ArgumentNullException ("value", 
                            "Overwrite value can't be null."), this);
                }
            }

            public TBuilder GetOverwriteBuilder<TNode,TBuilder> (IBuilderFactory <TNode,TBuilder> factory)
                where TNode : DrOverwriteClause
                where TBuilder : BaseBuilder, IAstBuilder <TNode>        
            {
                return ((IBaseBuilder)this).GetBuilder<DrOverwriteClause, TNode, TBuilder>(factory, ref overwrite);
            }
               
            public void SetOverwriteBuilder <TNode> (IAstBuilder <TNode> builder)
                where TNode : DrOverwriteClause
            {   
                overwrite.SetBuilder (builder, this);
            }

            public MemberProxy <DrOverwriteClause> GetOverwriteSlot ()
            {
                return CreateMemberProxy<Builder,DrOverwriteClause>(this, b => ref b.overwrite);
            }

            public SqlInsertIntoValues Values
            {
                get { return values.Value; }

                set
                {
                    values.SetValue(value ?? throw new ArgumentNullException ("value", 
                            "Values value can't be null."), this);
                }
            }

            public TBuilder GetValuesBuilder<TNode,TBuilder> (IBuilderFactory <TNode,TBuilder> factory)
                where TNode : SqlInsertIntoValues
                where TBuilder : BaseBuilder, IAstBuilder <TNode>        
            {
                return ((IBaseBuilder)this).GetBuilder<SqlInsertIntoValues, TNode, TBuilder>(factory, ref values);
            }
               
            public void SetValuesBuilder <TNode> (IAstBuilder <TNode> builder)
                where TNode : SqlInsertIntoValues
            {   
                values.SetBuilder (builder, this);
            }

            public MemberProxy <SqlInsertIntoValues> GetValuesSlot ()
            {
                return CreateMemberProxy<Builder,SqlInsertIntoValues>(this, b => ref b.values);
            }

            public DrPartitionedBy PartitionedBy
            {
                get { return partitionedBy.Value; }

                set
                {
                    partitionedBy.SetValue(value ?? throw new ArgumentNullException ("value", 
                            "PartitionedBy value can't be null."), this);
                }
            }

            public TBuilder GetPartitionedByBuilder<TNode,TBuilder> (IBuilderFactory <TNode,TBuilder> factory)
                where TNode : DrPartitionedBy
                where TBuilder : BaseBuilder, IAstBuilder <TNode>        
            {
                return ((IBaseBuilder)this).GetBuilder<DrPartitionedBy, TNode, TBuilder>(factory, ref partitionedBy);
            }
               
            public void SetPartitionedByBuilder <TNode> (IAstBuilder <TNode> builder)
                where TNode : DrPartitionedBy
            {   
                partitionedBy.SetBuilder (builder, this);
            }

            public MemberProxy <DrPartitionedBy> GetPartitionedBySlot ()
            {
                return CreateMemberProxy<Builder,DrPartitionedBy>(this, b => ref b.partitionedBy);
            }

            public DrClusteredBy ClusteredBy
            {
                get { return clusteredBy.Value; }

                set
                {
                    // Unlike the other setters this does not throw on null, which matches
                    // ClusteredBy being optional on the node.
                    clusteredBy.SetValue(value, this);
                }
            }

            public TBuilder GetClusteredByBuilder<TNode,TBuilder> (IBuilderFactory <TNode,TBuilder> factory)
                where TNode : DrClusteredBy
                where TBuilder : BaseBuilder, IAstBuilder <TNode>        
            {
                return ((IBaseBuilder)this).GetBuilder<DrClusteredBy, TNode, TBuilder>(factory, ref clusteredBy);
            }
               
            /// <summary>
            /// This is a shortcut that uses the default DrClusteredBy factory and builder types.
            /// </summary>
            public DrClusteredBy.Builder GetClusteredByBuilder ()
            {
                return GetClusteredByBuilder<DrClusteredBy, DrClusteredBy.Builder>(DrClusteredBy.Factory);
            }
               
            public void SetClusteredByBuilder <TNode> (IAstBuilder <TNode> builder)
                where TNode : DrClusteredBy
            {   
                clusteredBy.SetBuilder (builder, this);
            }

            public MemberProxy <DrClusteredBy> GetClusteredBySlot ()
            {
                return CreateMemberProxy<Builder,DrClusteredBy>(this, b => ref b.clusteredBy);
            }

            protected override DrReplaceStatement BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the builder copies it. For overwrite, partitionedBy and
                    // clusteredBy, a nested builder's result wins over the stored value, and the
                    // clusteredBy result is wrapped in Option.New before being passed to Copy.
                    return Origin.Copy (insertionTarget.GetValue(), overwrite.Builder?.Build() ?? overwrite.Value, 
                        values.GetValue(), partitionedBy.Builder?.Build() ?? partitionedBy.Value, 
                        Option.New(clusteredBy.Builder?.Build() ?? clusteredBy.Value),
                        CopyTrackerToken);
                }

                try
                {       
                    // Without an origin, DrEmit.ReplaceStatement takes values before overwrite,
                    // which differs from the field order, and it also receives the builder's
                    // Comments.
                    return DrEmit.Instance.ReplaceStatement(insertionTarget.GetValue(), values.GetValue(), overwrite.Builder?.Build() ?? overwrite.Value, 
                        partitionedBy.Builder?.Build() ?? partitionedBy.Value, clusteredBy.Builder?.Build() ?? clusteredBy.Value, Comments);
                }
                catch (ArgumentNullException caught)
                {
                    // A null required member shows up as ArgumentNullException from the emit call,
                    // and GetMissingMemberException turns it into the builder's own missing-member
                    // exception.
                    throw GetMissingMemberException(caught);
                }
            }
        }
    }
}
