/*
 * Represents an Oracle loader transform node as an immutable syntax tree compound with three
 * required children: a column name, a From keyword and a transform option. Public construction
 * goes through validating constructors that reject null children, while the serializer and the
 * error paths use separate overloads. GetSlot, the serializer's WriteChildren and CreateObject all
 * visit the children in the same order, ColumnName, From, TransformOption, so reads line up with
 * writes. The nested Builder holds editable column name and option members and builds either by
 * copying its origin node or by calling OraEmit, and Copy and Replace also rebuild through
 * OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    
    /// <summary>
    /// Every instance built through the member constructors has all three members set; the
    /// error-node constructors assign none of them, so on error nodes they stay null.
    /// </summary>
    public class OraLoaderTransform : OraCompound 
              
    {
        
        public readonly SqlName ColumnName;
        
        public readonly SqlKeyword From;
        
        /// <summary>
        /// Typed as the abstract OraLoaderTransformOption, so any subclass of it, such as
        /// OraLoaderTransformNull, can fill this slot.
        /// </summary>
        public readonly OraLoaderTransformOption TransformOption;
        
        public const string NodeName = "LoaderTransform";
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as the serializer's Key; the nested Serializer reads it from this outer class.
        /// </summary>
        private const long uniqueKey = 639276723778547144L;
        
        /// <summary>
        /// Calls MemberValidation inside the chained-constructor argument so the null check runs
        /// before any field is set; the call either throws or returns true, and the ternary then
        /// passes columnName through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal OraLoaderTransform(SqlName columnName, SqlKeyword from, OraLoaderTransformOption transformOption) : 
                this(MemberValidation(columnName, from, transformOption)? columnName: null, from, transformOption, 0)
        {
        }
        
        /// <summary>
        /// Checks the members in declaration order and reports only the first null one: a non-null
        /// column name with a null from keyword throws ArgumentNullException with parameter name
        /// From, even if the option is null as well. The bool result exists only so the check can
        /// sit inside constructor initializers.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlName columnName, SqlKeyword from, OraLoaderTransformOption transformOption)
        {
            var __string = ((columnName == null)? "ColumnName": (((from == null)? "From": ((transformOption == null)? "TransformOption": null))));
            if ((__string != null))
            {
                throw new System.ArgumentNullException(__string, "OraLoaderTransform must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the
        /// validating internal constructor, so callers such as Serializer.CreateObject can assign
        /// members without the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransform(SqlName columnName, SqlKeyword from, OraLoaderTransformOption transformOption, int __filler) : 
                base(0)
        {
            this.ColumnName = columnName;
            this.From = from;
            this.TransformOption = transformOption;
        }
        
        /// <summary>
        /// Same validation trick as the three-member constructor, with a source location added; the
        /// target constructor passes false to the base as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal OraLoaderTransform(SqlName columnName, SqlKeyword from, OraLoaderTransformOption transformOption, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(columnName, from, transformOption)? columnName: null), from, transformOption)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransform(ref LocationInfo locationInfo, SqlName columnName, SqlKeyword from, OraLoaderTransformOption transformOption) : 
                base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.From = from;
            this.TransformOption = transformOption;
        }
        
        /// <summary>
        /// Error-node constructors: none of them assigns ColumnName, From or TransformOption, so
        /// those fields stay null on such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransform(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to build an error node from a run of plain atoms.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraLoaderTransform(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location; it always passes true as the error
        /// flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraLoaderTransform(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransform(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return OraConstants.LoaderTransform;
            }
        }
        
        /// <summary>
        /// Maps indices 0, 1 and 2 to ColumnName, From and TransformOption; this order must agree
        /// with SlotCount and the serializer, and any other index, negative ones included, throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ColumnName);
                case 1:
                    return slot.Fill(this.From);
                case 2:
                    return slot.Fill(this.TransformOption);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of indices GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// Hides the base Factory with one typed to this node and its Builder; the instance is
        /// created on first access and then reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public new static Zenletia.Common.AST.Factory<OraLoaderTransform, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Null arguments keep the current child, so a copy never loses a member, and From has no
        /// parameter at all and is always carried over. For example, Copy(columnName: x) yields a
        /// node with x, the same From and the same option, and the result is then handed to
        /// TrackCopy with the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public OraLoaderTransform Copy(SqlName columnName = null, OraLoaderTransformOption transformOption = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateLoaderTransform((columnName ?? this.ColumnName), this.From, (transformOption ?? this.TransformOption));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the replacer context to each of the three children and rebuilds the node from
        /// the results through OraEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLoaderTransform(ctx.Apply(this.ColumnName), ctx.Apply(this.From), ctx.Apply(this.TransformOption));
        }
        
        /// <summary>
        /// Supplies error nodes and builders to the shared factory machinery; both error nodes come
        /// from constructors that leave the members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraLoaderTransform, Builder>
        {
            
            protected override OraLoaderTransform CreateErrorNode(ref LocationInfo location)
            {
                return new OraLoaderTransform(ref location);
            }
            
            protected override OraLoaderTransform CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraLoaderTransform(text);
            }
            
            public override Builder CreateBuilder(OraLoaderTransform node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export attribute publishes this serializer under the ISerializerDelegate
        /// contract so a composition container can discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraLoaderTransform>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the three children in slot order; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(OraLoaderTransform node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                ctx.Write(node.From);
                ctx.Write(node.TransformOption);
            }
            
            /// <summary>
            /// Casts each child read back to its member type and uses the non-validating overload,
            /// so members are assigned as read without a null check.
            /// </summary>
            protected override OraLoaderTransform CreateObject(SerializerContext ctx)
            {
                return new OraLoaderTransform(((SqlName)(ctx.Read())), ((SqlKeyword)(ctx.Read())), ((OraLoaderTransformOption)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Edits a node's column name and transform option; there is no member for the From
        /// keyword, which is either copied from the origin or left to OraEmit.LoaderTransform.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraLoaderTransform>
        {
            
            private BaseBuilder.Member<SqlName> columnName;
            
            private BaseBuilder.Member<OraLoaderTransformOption> transformOption;
            
            /// <summary>
            /// With an origin, seeds both members from it by assigning Value directly, which skips
            /// the null-rejecting setters; without one, the members start unset.
            /// </summary>
            public Builder(OraLoaderTransform origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.columnName.Value = origin.ColumnName;
                    this.transformOption.Value = origin.TransformOption;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.LoaderTransform;
                }
            }
            
            public SqlName ColumnName
            {
                get
                {
                    return this.columnName.Value;
                }
                set
                {
                    this.columnName.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnName value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Passes the column name member by reference to GetBuilder along with the factory, so
            /// the name can be edited through a nested builder before this one builds.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
            }
            
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The static lambda returns a reference to the field, letting the proxy reach this
            /// builder's column name member without capturing the builder.
            /// </summary>
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.columnName);
            }
            
            public OraLoaderTransformOption TransformOption
            {
                get
                {
                    return this.transformOption.Value;
                }
                set
                {
                    this.transformOption.SetValue(value ?? throw new System.ArgumentNullException("value", "TransformOption value can't be null."), this);
                }
            }
            
            public TBuilder GetTransformOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLoaderTransformOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraLoaderTransformOption, TNode, TBuilder>(factory, ref this.transformOption);
            }
            
            public void SetTransformOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLoaderTransformOption
            {
                this.transformOption.SetBuilder(builder, this);
            }
            
            public MemberProxy<OraLoaderTransformOption> GetTransformOptionSlot()
            {
                return CreateMemberProxy<Builder, OraLoaderTransformOption>(this, static builder => ref builder.transformOption);
            }
            
            /// <summary>
            /// With an origin, builds by Copy, so any member whose GetValue is null falls back to
            /// the origin's child, and the copy is tracked with CopyTrackerToken. Without one,
            /// OraEmit.LoaderTransform gets the two members and the comments, and an
            /// ArgumentNullException from it is rethrown as the missing-member exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override OraLoaderTransform BuildImpl()
            {
                if ((base.Origin != null))
                {
                    return base.Origin.Copy(this.columnName.GetValue(), this.transformOption.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.LoaderTransform(this.columnName.GetValue(), this.transformOption.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    throw base.GetMissingMemberException(exc);
                }
            }
        }
    }
}
