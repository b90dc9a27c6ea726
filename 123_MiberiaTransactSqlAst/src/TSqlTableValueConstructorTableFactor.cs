/*
 * Represents a T-SQL table factor whose source is a table value constructor. The node stores that
 * constructor itself and leaves the table factor options to the SqlTableFactor base. The internal
 * constructors reject a null member before storing it. The protected constructors store values
 * unchecked, or build error nodes from a location, raw text or a plain atom. GetSlot exposes the
 * two children by index for traversal, Copy and Replace produce new nodes through TSqlEmit, and
 * the nested Serializer writes and reads the children in one fixed order. The nested Builder
 * collects edits, optionally starting from an existing node, and turns them back into a node in
 * BuildImpl.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;
    using Zenletia.Common;
    
    /// <summary>
    /// Implements ITSqlAst on top of the ANSI SqlTableFactor base; the base constructors receive
    /// the options, while this class keeps only the constructor member.
    /// </summary>
    public class TSqlTableValueConstructorTableFactor
        : SqlTableFactor
        , ITSqlAst
    {
        /// <summary>
        /// Assigned once in a constructor; stays null on error nodes built by the location, text or
        /// PlainAtom constructors.
        /// </summary>
        [FirstAttribute()]
        public readonly TSqlTableValueConstructor TableValueConstructor;
    

        public const string NodeName = "TableValueConstructorTableFactor";
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        
        private static NodeFactory factory;
    
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data, so it
        /// has to stay distinct from the other node types' keys.
        /// </summary>
        private const long uniqueKey = 639276723842602409L;
        
        
        /// <summary>
        /// Validated entry point: MemberValidation runs inside the constructor initializer and
        /// either throws or yields true, so the stored value is always the argument itself; the
        /// trailing 0 only selects the unchecked overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TSqlTableValueConstructorTableFactor(TSqlTableValueConstructor tableValueConstructor, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(tableValueConstructor, options)  ? tableValueConstructor : null, options, 0)
        {
        }
        
        
        /// <summary>
        /// Checks the members in declaration order and reports only the first null one. For
        /// example, if both are null, the ArgumentNullException names "TableValueConstructor".
        /// Returning a bool lets the call sit inside a constructor initializer expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation (TSqlTableValueConstructor tableValueConstructor, Sequence<ISqlTableFactorOption> options)
        {
            string parameter =
                tableValueConstructor is null ? "TableValueConstructor" :
                options is null ? "Options" :null;
    
            if (!(parameter is null))
                throw new System.ArgumentNullException(
                    parameter,
                    $"{nameof(TSqlTableValueConstructorTableFactor)} must not contain null members.");
    
            return true;
        }
        
        
        
        /// <summary>
        /// Unchecked overload, told apart from the validated one only by the int filler;
        /// Serializer.CreateObject uses it, so deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlTableValueConstructorTableFactor(TSqlTableValueConstructor tableValueConstructor, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0)
        {
            // Every constructor reads the static InitToken, copied from
            // TSqlLanguageServices.InitToken, before any member is assigned.
            var initToken = InitToken;
            this.TableValueConstructor = tableValueConstructor;
         
        }
        
        /// <summary>
        /// Same null checks as the two-argument constructor, with the source location forwarded to
        /// the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TSqlTableValueConstructorTableFactor(TSqlTableValueConstructor tableValueConstructor, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableValueConstructor, options) ? tableValueConstructor : null, options)
        {
        }
        
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlTableValueConstructorTableFactor(ref LocationInfo locationInfo, TSqlTableValueConstructor tableValueConstructor, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            var initToken = InitToken;
            this.TableValueConstructor = tableValueConstructor;
         
        }
       
        
        /// <summary>
        /// Builds a node with no members and passes the flag through to the base as its error
        /// marker.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlTableValueConstructorTableFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var initToken = InitToken;
        }
        
        /// <summary>
        /// Error node made from raw text atoms, as NodeFactory.CreateErrorNode does for text; both
        /// members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TSqlTableValueConstructorTableFactor(Sequence<PlainAtom> text)
            : base(text)
        {
            var initToken = InitToken;
        }
        
        /// <summary>
        /// Error node at a location; it always passes true as the base error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TSqlTableValueConstructorTableFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var initToken = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlTableValueConstructorTableFactor(PlainAtom node)
            : base(node)
        {
            var initToken = InitToken;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType => TSqlConstants.TableValueConstructorTableFactor;
    
        /// <summary>
        /// Slot 0 fills the constructor node and slot 1 delegates to the options sequence. Any
        /// other index throws, so SlotCount has to stay 2 to keep traversal in range.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(TableValueConstructor);
            if (index == 1)
                return this.Options.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount => 2;
    
        /// <summary>
        /// Created on first access, stored in the static field, then returned by later calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        static public Factory<TSqlTableValueConstructorTableFactor, TSqlTableValueConstructorTableFactor.Builder> Factory => factory ?? ( 
            factory = new NodeFactory());
    
        /// <summary>
        /// Base-class copy hook: passing null for the constructor makes Copy keep the current one,
        /// so only the options and the tracking change.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
            => this.Copy(null, options, trackerTokenSource) ;

        /// <summary>
        /// A null argument means "keep the existing member". For example, Copy(options: newOpts)
        /// yields a node with this TableValueConstructor and newOpts. The result and the token
        /// source are then handed to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TSqlTableValueConstructorTableFactor Copy(TSqlTableValueConstructor tableValueConstructor = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateTableValueConstructorTableFactor(tableValueConstructor ?? this.TableValueConstructor, options ?? this.Options);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Rebuilds the node from each child after the replacer context has been applied to it,
        /// through TSqlEmit as Copy does but without calling TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTableValueConstructorTableFactor(
                ctx.Apply(this.TableValueConstructor), ctx.Apply(this.Options));
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public sealed override LanguageServices Services => TSqlLanguageServices.Instance;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory: Factory<TSqlTableValueConstructorTableFactor, Builder>
        {
            protected override TSqlTableValueConstructorTableFactor CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlTableValueConstructorTableFactor(ref location);
            }
            
            protected override TSqlTableValueConstructorTableFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlTableValueConstructorTableFactor(text);
            }
            
            public override TSqlTableValueConstructorTableFactor.Builder CreateBuilder(TSqlTableValueConstructorTableFactor node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate; WriteChildren and CreateObject must use the same
        /// order, constructor first and options second.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTableValueConstructorTableFactor>
        {
            public sealed override long Key => uniqueKey;
    
            protected override void WriteChildren(TSqlTableValueConstructorTableFactor node, SerializerContext ctx)
            {
                ctx.Write(node.TableValueConstructor);
                node.Options.Serialize(ctx);
            }
    
            
            /// <summary>
            /// Goes through the unchecked filler constructor, so values read back from the stream
            /// are stored without MemberValidation.
            /// </summary>
            protected override TSqlTableValueConstructorTableFactor CreateObject(SerializerContext ctx)
            {
                return new TSqlTableValueConstructorTableFactor(
                    (TSqlTableValueConstructor)ctx.Read(),
                    Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlTableValueConstructorTableFactor>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's constructor and options, so
            /// unedited members carry into BuildImpl; without one, both start unset.
            /// </summary>
            public Builder(TSqlTableValueConstructorTableFactor origin = null)
                : base (origin)
            {
                if (!(origin is null))
                {
                    this.tableValueConstructor.Value = origin.TableValueConstructor;
                    this.options = origin.Options;
                }
            }
            
            public override int TypeId => TSqlConstants.TableValueConstructorTableFactor;
            
            private Member<TSqlTableValueConstructor> tableValueConstructor;
            
            public TSqlTableValueConstructor TableValueConstructor
            {
                get
                {
                    return this.tableValueConstructor.Value;
                }
                set
                {
                    // Rejects null at assignment time instead of leaving it for BuildImpl to
                    // detect.
                    this.tableValueConstructor.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(this.TableValueConstructor)} value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a child builder for the constructor slot through the base GetBuilder with
            /// the given factory; once a child builder exists, BuildImpl builds it in place of the
            /// stored value.
            /// </summary>
            public TBuilder GetTableValueConstructorBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                 where TNode : TSqlTableValueConstructor
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.tableValueConstructor);
            }
            
            public TSqlTableValueConstructor.Builder GetTableValueConstructorBuilder()
            {
                return this.GetTableValueConstructorBuilder(TSqlTableValueConstructor.Factory);
            }
            
            public void SetTableValueConstructorBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : TSqlTableValueConstructor
            {
                this.tableValueConstructor.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Exposes the constructor slot through a proxy built on a ref to the backing field, so
            /// writes through the proxy land in this builder.
            /// </summary>
            public MemberProxy<TSqlTableValueConstructor> GetTableValueConstructorSlot()
            {
                return CreateMemberProxy<Builder, TSqlTableValueConstructor>(this, (static builder => ref builder.tableValueConstructor));
            }
            
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
            private Sequence<ISqlTableFactorOption> options;
            
            /// <summary>
            /// Created lazily from the current options; once it exists, BuildImpl uses its built
            /// result instead of the plain options field.
            /// </summary>
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => this.optionsBuilder ??
                (this.optionsBuilder = this.CreateSequenceBuilder(this.options));
            
            public Sequence<ISqlTableFactorOption> Options
            {
                get
                {
                    return this.options;
                }
                set
                {
                    // Replacing the sequence discards any sequence builder, so earlier edits made
                    // through OptionsBuilder no longer override this value.
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }
            
            /// <summary>
            /// A child builder's result wins over the stored value for each member. With an origin,
            /// the node comes from Origin.Copy, so TrackCopy applies, and an untouched builder
            /// yields the origin's own constructor and options. Without an origin, TSqlEmit creates
            /// the node, and an ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override TSqlTableValueConstructorTableFactor BuildImpl()
            {
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(
                        tableValueConstructor: (this.tableValueConstructor.Builder as IBuilder<TSqlTableValueConstructor>)?.Build() ?? this.tableValueConstructor.Value,
                        options: (this.optionsBuilder as BaseBuilder<Sequence<ISqlTableFactorOption>>)?.Build() ?? this.options,
                        trackerTokenSource: this.CopyTrackerToken);
                }
            
                try
                {
                    return TSqlEmit.Instance.TableValueConstructorTableFactor(
                        tableValueConstructor: (this.tableValueConstructor.Builder as IBuilder<TSqlTableValueConstructor>)?.Build() ?? this.tableValueConstructor.Value,
                        options: (this.optionsBuilder as BaseBuilder<Sequence<ISqlTableFactorOption>>)?.Build() ?? this.options);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
