/*
 * Models a Python global statement as an immutable syntax-tree node that holds the keyword and a
 * comma-separated sequence of PyGlobalStatName children. The internal constructors check both
 * members for null before storing them, while the error-node constructors leave them unassigned.
 * Tree walkers reach the two children through SlotCount and GetSlot, and the nested Serializer
 * writes and reads them in a fixed order under uniqueKey. Copy, Replace and the Builder never
 * change this node; they make new ones through PyEmit.Instance. The Builder either edits an
 * existing node through Copy or assembles a fresh one from its names and collected comments.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    ///<summary>
    ///<code>
    ///GlobalStat  
    ///   :&lt;Global&gt;
    ///      GlobalStatNames
    ///   ;  **EndNode
    ///  ;
    ///</code>
    ///</summary>
    public class PyGlobalStat : PySmallStat, IPyVariableDecl
    {
        ///<summary>
        /// <code>&lt;Global&gt;</code>
        ///</summary>
        public readonly PyKeyword Global;

        ///<summary>
        /// <code>GlobalStatNames</code>
        ///</summary>
        public readonly Sequence<PyGlobalStatName, PyComma> GlobalStatNames;

        /// <summary>
        /// Used when only one name is wanted, even if the statement declares several.
        /// </summary>
        public override string GetName()
        {
            // For global a, b the result is a; when the sequence is empty, FirstOrDefault yields
            // null and the ?. stops there, so the method returns null.
            return GlobalStatNames.FirstOrDefault()?.GetName();
        }

        public override string[] GetNames()
        { 
            // Keeps source order, so global a, b yields an array of a then b; an empty sequence
            // gives an empty array, not null.
            return GlobalStatNames.Select(s => s.GetName()).ToArray(); 
        }

        /// <summary>
        /// Backing field for Factory property, don't use it directly
        /// </summary>
        private static Factory507 factory = null;
        ///<summary>
        ///AST node name
        /// <code>GlobalStat</code>
        ///</summary>
        public const string NodeName = "GlobalStat";
        /// <summary>
        /// The nested Serializer exposes this as its Key, which ties stored data to this node type.
        /// </summary>
        private const Int64 uniqueKey = 638309936253378500L;

        ///<summary>
        /// Initialize a new PyGlobalStat instance.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyGlobalStat(
                PyKeyword @global
            , Sequence<PyGlobalStatName, PyComma> globalStatNames)
                : this(MemberValidation(@global, globalStatNames)? @global:default, globalStatNames, default)
        {
        }
        
        /// <summary>
        /// Validation of not null members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(
                PyKeyword @global
            , Sequence<PyGlobalStatName, PyComma> globalStatNames)
        {
            string member = null;
            // Global is checked first, so when both arguments are null the exception names Global;
            // a null result means both members are present.
            member = @global == null? nameof(Global): globalStatNames == null? nameof(GlobalStatNames): null;
            // The exception's parameter name is the member name, not the constructor argument
            // name.
            if (member != null)
                throw new ArgumentNullException(member, $"{(nameof(PyGlobalStat))} must not contain null members.");
            // Reached only when both members are present; returning true lets the constructor
            // initializers embed the check in a conditional expression, so it runs before the
            // chained constructor.
            return true;
        }

        /// <summary>
        /// Initialize a new PyGlobalStat instance with a filler value just to avoid collision with the built-in initializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStat(
                PyKeyword @global
            , Sequence<PyGlobalStatName, PyComma> globalStatNames
            , int __filler)
                : base(0)
        {
            // Stores the members as given; the null check lives in the internal constructor that
            // chains here, so direct callers such as the Serializer get no check.
            this.Global = @global;
            this.GlobalStatNames = globalStatNames;
        }

        ///<summary>
        /// Initialize a new PyGlobalStat instance.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal PyGlobalStat(
                PyKeyword @global
            , Sequence<PyGlobalStatName, PyComma> globalStatNames
            , ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(@global, globalStatNames)? @global:default, globalStatNames)
        {
        }
        
        /// <summary>
        /// Initialize a new PyGlobalStat instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStat(
                ref LocationInfo locationInfo
            , PyKeyword @global
            , Sequence<PyGlobalStatName, PyComma> globalStatNames)
                : base(ref locationInfo, false)
        {
            // Same assignments as the filler constructor, but here the base receives the location
            // and false, which marks the node as not an error.
            this.Global = @global;
            this.GlobalStatNames = globalStatNames;
        }
        
        ///<summary>
        /// Initialize a new PyGlobalStat instance marking it as an error.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
        ///<summary>
        /// Initialize a new list node.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyGlobalStat(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        ///<summary>
        /// Initialize a new PyGlobalStat instance.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal PyGlobalStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        ///<summary>
        /// Overloaded constructor for PyGlobalStat because ErrorNodeWithDafaultValue exists.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected PyGlobalStat(PlainAtom node)
            : base(node)
        {
        }
    
        ///<summary>
        ///Diagnostic name
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        { 
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // The Builder's TypeId returns the same constant, so a node and its builder report
                // one type code.
                return PyConstants.GlobalStat;
            }
        }

        ///<summary>
        /// Returns child at specific index.
        /// <param name="slot">Contains ref the found node.</param>
        /// <param name="index">Index to search for the slot.</param>
        /// <throws>ArgumentException</throws>
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword, passed as a single node to slot.Fill.
            if (index == 0)
                return slot.Fill(Global);
            // Slot 1 lets the sequence fill the slot through its own Fill, unlike the keyword.
            if (index == 1)
                return GlobalStatNames.Fill(ref slot);
            // Any other index, negatives included, throws; only 0 and 1 are valid, matching
            // SlotCount.
            throw new ArgumentException("Index out of bounds");
        }
        
        ///<summary>
        /// Returns children count.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        { 
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // The two children are Global and GlobalStatNames, in the order GetSlot serves
                // them.
                return 2;
            }
        }

        ///<summary>
        /// AST Factory.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<PyGlobalStat, Builder> Factory 
        {
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            get
            {
                // Creates the factory on first access and reuses it through the backing field
                // afterwards.
                return factory ?? (factory = new Factory507());
            }
        }

        ///<summary>
        /// Clones instance, modifying just indicated nodes.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public PyGlobalStat Copy(
                   Sequence<PyGlobalStatName, PyComma> globalStatNames = default
                 , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Keeps this node's keyword and uses the given names when they are non-null, otherwise
            // the current ones; a call with no arguments therefore gives a new node with the same
            // children.
            var result = PyEmit.Instance.CreateGlobalStat(this.Global, globalStatNames ?? this.GlobalStatNames);
            // Records the result as a copy of this node, passing along the optional tracker token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        ///<summary>
        /// Clone node using the given replacer context.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over both children and builds a new node from whatever it returns,
            // so the keyword can be replaced here, which Copy does not allow.
            return PyEmit.Instance.CreateGlobalStat(ctx.Apply(this.Global), ctx.Apply(this.GlobalStatNames));
        }

        /// <summary>
        /// Concrete implementation for the AST factory.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class Factory507 : Factory<PyGlobalStat, Builder>
        {
            ///<summary>
            /// Creates error node that represents a syntactic problem
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            protected override PyGlobalStat CreateErrorNode(ref LocationInfo location)
            {
                // Syntactic error nodes carry only a location; Global and GlobalStatNames stay
                // unassigned.
                return new PyGlobalStat(ref location);
            }
            
            ///<summary>
            /// Creates error node that represents a semantic problem
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            protected override PyGlobalStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Semantic error nodes keep the raw atom text instead of structured members.
                return new PyGlobalStat(text);
            }
            
            ///<summary>
            /// Creates a new builder instance.
            ///</summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            public override Builder CreateBuilder(PyGlobalStat node)
            {
                // Builders made here start from the given node, so their BuildImpl takes the Copy
                // path.
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyGlobalStat>
        {
            public override Int64 Key => PyGlobalStat.uniqueKey;
            
            /// <summary>
            /// Writes the keyword before the names; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(PyGlobalStat node, SerializerContext ctx)
            {
                ctx.Write(node.Global);
                node.GlobalStatNames.Serialize(ctx);
            }
            
            protected override PyGlobalStat CreateObject(SerializerContext ctx)
            {
                // The trailing default binds to the int filler, so deserialization goes straight
                // to the field-assigning constructor and MemberValidation does not run.
                return new PyGlobalStat((PyKeyword)ctx.Read(), Sequence<PyGlobalStatName, PyComma>.Read(ctx)
                , default);
            }
        }

        /// <summary>
        /// Nodes builder.
        ///</summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyGlobalStat>
        {
            
            /// <summary>
            /// Plain sequence value, used at build time unless a sequence builder has been created.
            /// </summary>
            private Sequence<PyGlobalStatName, PyComma> globalStatNames;
            /// <summary>
            /// Created lazily from globalStatNames; once it exists, its Build result takes
            /// precedence over globalStatNames in BuildImpl.
            /// </summary>
            private SequenceBuilder<PyGlobalStatName, PyComma> globalStatNamesBuilder;
            
            /// <summary>
            /// Initializes a new instance of the Builder.
            ///</summary>
            public Builder(PyGlobalStat origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's names, so an untouched builder reproduces them.
                    this.globalStatNames = origin.GlobalStatNames;
                }
            }
            
            public override int TypeId 
            { 
                get
                {
                    return PyConstants.GlobalStat;
                }
            }
            
            public SequenceBuilder<PyGlobalStatName, PyComma> GlobalStatNamesBuilder
            {
                get 
                {
                    // Seeds the sequence builder from the current globalStatNames on first access;
                    // later edits to the list go through this builder.
                    return globalStatNamesBuilder ?? (globalStatNamesBuilder = CreateSequenceBuilder(globalStatNames));
                }
            }

            public Sequence<PyGlobalStatName, PyComma> GlobalStatNames 
            { 
                get
                {
                    return globalStatNames;
                }
                set
                {
                    globalStatNames = value;
                    SetModified();
                    // Assigning a whole sequence discards any pending sequence builder, so its
                    // edits are lost and the next GlobalStatNamesBuilder access starts again from
                    // this value.
                    globalStatNamesBuilder = null;
                }
            }

            protected override PyGlobalStat BuildImpl()
            {
                // With an origin, the builder can only swap the names through Copy, so the
                // origin's keyword is always kept.
                if (this.Origin != null)
                {
                    // The ?? takes the built sequence when a sequence builder exists, otherwise
                    // the plain field; if that field is null, Copy falls back on the origin's
                    // names.
                    return this.Origin.Copy(this.globalStatNamesBuilder?.Build() ?? this.globalStatNames, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the names and the collected Comments are passed; no
                    // keyword is given to this call.
                    return PyEmit.Instance.GlobalStat(this.globalStatNamesBuilder?.Build() ?? this.globalStatNames
                 , Comments);
                }
                catch (ArgumentNullException  e)
                {
                    // Throws whatever GetMissingMemberException returns for the caught exception,
                    // in place of the original ArgumentNullException.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
